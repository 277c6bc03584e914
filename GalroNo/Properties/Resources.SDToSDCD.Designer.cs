namespace GalroNo.Properties {
    public partial class Resources {

        public static string SD_Station02 {
            get {
                return ResourceManager.GetString("SD_Station02", resourceCulture);
            }
        }
        
        public static string SD_Station02_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station02_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station03 {
            get {
                return ResourceManager.GetString("SD_Station03", resourceCulture);
            }
        }

        public static string SD_Station03_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station03_ToolTip", resourceCulture);
            }
        }

        public static string SD_Station04 {
            get {
                return ResourceManager.GetString("SD_Station04", resourceCulture);
            }
        }
        
        public static string SD_Station04_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station04_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station05 {
            get {
                return ResourceManager.GetString("SD_Station05", resourceCulture);
            }
        }
        
        public static string SD_Station05_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station05_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station06 {
            get {
                return ResourceManager.GetString("SD_Station06", resourceCulture);
            }
        }
        
        public static string SD_Station06_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station06_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station07 {
            get {
                return ResourceManager.GetString("SD_Station07", resourceCulture);
            }
        }
        
        public static string SD_Station07_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station07_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station08 {
            get {
                return ResourceManager.GetString("SD_Station08", resourceCulture);
            }
        }
        
        public static string SD_Station08_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station08_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station09 {
            get {
                return ResourceManager.GetString("SD_Station09", resourceCulture);
            }
        }
        
        public static string SD_Station09_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station09_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station10 {
            get {
                return ResourceManager.GetString("SD_Station10", resourceCulture);
            }
        }
        
        public static string SD_Station10_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station10_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station11 {
            get {
                return ResourceManager.GetString("SD_Station11", resourceCulture);
            }
        }
        
        public static string SD_Station11_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station11_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station12 {
            get {
                return ResourceManager.GetString("SD_Station12", resourceCulture);
            }
        }
        
        public static string SD_Station12_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station12_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station13 {
            get {
                return ResourceManager.GetString("SD_Station13", resourceCulture);
            }
        }
        
        public static string SD_Station13_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station13_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station15 {
            get {
                return ResourceManager.GetString("SD_Station15", resourceCulture);
            }
        }
        
        public static string SD_Station15_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station15_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station16 {
            get {
                return ResourceManager.GetString("SD_Station16", resourceCulture);
            }
        }
        
        public static string SD_Station16_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station16_ToolTip", resourceCulture);
            }
        }

        public static string SD_Station17 {
            get {
                return ResourceManager.GetString("SD_Station17", resourceCulture);
            }
        }
        
        public static string SD_Station17_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station17_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station18 {
            get {
                return ResourceManager.GetString("SD_Station18", resourceCulture);
            }
        }
        
        public static string SD_Station18_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station18_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station19 {
            get {
                return ResourceManager.GetString("SD_Station19", resourceCulture);
            }
        }
        
        public static string SD_Station19_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station19_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station20 {
            get {
                return ResourceManager.GetString("SD_Station20", resourceCulture);
            }
        }
        
        public static string SD_Station20_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station20_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station21 {
            get {
                return ResourceManager.GetString("SD_Station21", resourceCulture);
            }
        }

        public static string SD_Station21_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station21_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station22 {
            get {
                return ResourceManager.GetString("SD_Station22", resourceCulture);
            }
        }
        
        public static string SD_Station22_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station22_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station23 {
            get {
                return ResourceManager.GetString("SD_Station23", resourceCulture);
            }
        }
        
        public static string SD_Station23_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station23_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station24 {
            get {
                return ResourceManager.GetString("SD_Station24", resourceCulture);
            }
        }
        
        public static string SD_Station24_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station24_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station25 {
            get {
                return ResourceManager.GetString("SD_Station25", resourceCulture);
            }
        }
        
        public static string SD_Station25_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station25_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station26 {
            get {
                return ResourceManager.GetString("SD_Station26", resourceCulture);
            }
        }
        
        public static string SD_Station26_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station26_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Station27 {
            get {
                return ResourceManager.GetString("SD_Station27", resourceCulture);
            }
        }
        
        public static string SD_Station27_ToolTip {
            get {
                return ResourceManager.GetString("SD_Station27_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier01 {
            get {
                return ResourceManager.GetString("SD_Supplier01", resourceCulture);
            }
        }
        
        public static string SD_Supplier01_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier01_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier02 {
            get {
                return ResourceManager.GetString("SD_Supplier02", resourceCulture);
            }
        }
        
        public static string SD_Supplier02_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier02_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier03 {
            get {
                return ResourceManager.GetString("SD_Supplier03", resourceCulture);
            }
        }
        
        public static string SD_Supplier03_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier03_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier04 {
            get {
                return ResourceManager.GetString("SD_Supplier04", resourceCulture);
            }
        }
        
        public static string SD_Supplier04_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier04_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier05 {
            get {
                return ResourceManager.GetString("SD_Supplier05", resourceCulture);
            }
        }
        
        public static string SD_Supplier05_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier05_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier06 {
            get {
                return ResourceManager.GetString("SD_Supplier06", resourceCulture);
            }
        }
        
        public static string SD_Supplier07 {
            get {
                return ResourceManager.GetString("SD_Supplier07", resourceCulture);
            }
        }
        
        public static string SD_Supplier08 {
            get {
                return ResourceManager.GetString("SD_Supplier08", resourceCulture);
            }
        }
        
        public static string SD_Supplier09 {
            get {
                return ResourceManager.GetString("SD_Supplier09", resourceCulture);
            }
        }
        
        public static string SD_Supplier09_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier09_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier09_Unit {
            get {
                return ResourceManager.GetString("SD_Supplier09_Unit", resourceCulture);
            }
        }
        
        public static string SD_Supplier10 {
            get {
                return ResourceManager.GetString("SD_Supplier10", resourceCulture);
            }
        }
        
        public static string SD_Supplier10_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier10_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier11 {
            get {
                return ResourceManager.GetString("SD_Supplier11", resourceCulture);
            }
        }
        
        public static string SD_Supplier11_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier11_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier12 {
            get {
                return ResourceManager.GetString("SD_Supplier12", resourceCulture);
            }
        }

        public static string SD_Supplier12_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier12_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier13 {
            get {
                return ResourceManager.GetString("SD_Supplier13", resourceCulture);
            }
        }
        
        public static string SD_Supplier14 {
            get {
                return ResourceManager.GetString("SD_Supplier14", resourceCulture);
            }
        }

        public static string SD_Supplier14_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier14_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier15 {
            get {
                return ResourceManager.GetString("SD_Supplier15", resourceCulture);
            }
        }
        
        public static string SD_Supplier15_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier15_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier16 {
            get {
                return ResourceManager.GetString("SD_Supplier16", resourceCulture);
            }
        }
        
        public static string SD_Supplier16_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier16_ToolTip", resourceCulture);
            }
        }

        public static string SD_Supplier17 {
            get {
                return ResourceManager.GetString("SD_Supplier17", resourceCulture);
            }
        }

        public static string SD_Supplier17_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier17_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier18 {
            get {
                return ResourceManager.GetString("SD_Supplier18", resourceCulture);
            }
        }
        
        public static string SD_Supplier18_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier18_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier19 {
            get {
                return ResourceManager.GetString("SD_Supplier19", resourceCulture);
            }
        }
        
        public static string SD_Supplier19_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier19_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier20 {
            get {
                return ResourceManager.GetString("SD_Supplier20", resourceCulture);
            }
        }
        
        public static string SD_Supplier20_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier20_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier21 {
            get {
                return ResourceManager.GetString("SD_Supplier21", resourceCulture);
            }
        }

        public static string SD_Supplier21_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier21_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier22 {
            get {
                return ResourceManager.GetString("SD_Supplier22", resourceCulture);
            }
        }
        
        public static string SD_Supplier22_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier22_ToolTip", resourceCulture);
            }
        }

        public static string SD_Supplier23 {
            get {
                return ResourceManager.GetString("SD_Supplier23", resourceCulture);
            }
        }
        
        public static string SD_Supplier23_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier23_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier24 {
            get {
                return ResourceManager.GetString("SD_Supplier24", resourceCulture);
            }
        }
        
        public static string SD_Supplier24_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier24_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier25 {
            get {
                return ResourceManager.GetString("SD_Supplier25", resourceCulture);
            }
        }

        public static string SD_Supplier26 {
            get {
                return ResourceManager.GetString("SD_Supplier26", resourceCulture);
            }
        }

        public static string SD_Supplier27 {
            get {
                return ResourceManager.GetString("SD_Supplier27", resourceCulture);
            }
        }
        
        public static string SD_Supplier27_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier27_ToolTip", resourceCulture);
            }
        }

        public static string SD_Supplier28 {
            get {
                return ResourceManager.GetString("SD_Supplier28", resourceCulture);
            }
        }
        
        public static string SD_Supplier28_ToolTip {
            get {
                return ResourceManager.GetString("SD_Supplier28_ToolTip", resourceCulture);
            }
        }
        
        public static string SD_Supplier29 {
            get {
                return ResourceManager.GetString("SD_Supplier29", resourceCulture);
            }
        }
        
        public static string SD_Supplier29_Tooltip {
            get {
                return ResourceManager.GetString("SD_Supplier29_Tooltip", resourceCulture);
            }
        }
        
        public static string SD_Supplier30 {
            get {
                return ResourceManager.GetString("SD_Supplier30", resourceCulture);
            }
        }
        
        public static string SD_Supplier30_Tooltip {
            get {
                return ResourceManager.GetString("SD_Supplier30_Tooltip", resourceCulture);
            }
        }
        
        public static string SD_Valve_Coordinates {
            get {
                return ResourceManager.GetString("SD_Valve_Coordinates", resourceCulture);
            }
        }

        public static string SD_Valve_CoordinatesToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_CoordinatesToolTip", resourceCulture);
            }
        }
        
        public static string SD_Valve_CS {
            get {
                return ResourceManager.GetString("SD_Valve_CS", resourceCulture);
            }
        }

        public static string SD_Valve_CSToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_CSToolTip", resourceCulture);
            }
        }
        
        public static string SD_Valve_ID {
            get {
                return ResourceManager.GetString("SD_Valve_ID", resourceCulture);
            }
        }
        
        public static string SD_Valve_IDToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_IDToolTip", resourceCulture);
            }
        }
        
        public static string SD_Valve_Location {
            get {
                return ResourceManager.GetString("SD_Valve_Location", resourceCulture);
            }
        }
        
        public static string SD_Valve_Name {
            get {
                return ResourceManager.GetString("SD_Valve_Name", resourceCulture);
            }
        }
        
        public static string SD_Valve_NameToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_NameToolTip", resourceCulture);
            }
        }
        
        public static string SD_Valve_Network {
            get {
                return ResourceManager.GetString("SD_Valve_Network", resourceCulture);
            }
        }
        
        public static string SD_Valve_NetworkToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_NetworkToolTip", resourceCulture);
            }
        }

        public static string SD_Valve_Properties {
            get {
                return ResourceManager.GetString("SD_Valve_Properties", resourceCulture);
            }
        }
        
        public static string SD_Valve_State {
            get {
                return ResourceManager.GetString("SD_Valve_State", resourceCulture);
            }
        }

        public static string SD_Valve_StateToolTip {
            get {
                return ResourceManager.GetString("SD_Valve_StateToolTip", resourceCulture);
            }
        }

        public static string SD_Valve01 {
            get {
                return ResourceManager.GetString("SD_Valve01", resourceCulture);
            }
        }

        public static string SD_Valve02 {
            get {
                return ResourceManager.GetString("SD_Valve02", resourceCulture);
            }
        }

        public static string SD_Valve03 {
            get {
                return ResourceManager.GetString("SD_Valve03", resourceCulture);
            }
        }

        public static string SD_Valve04 {
            get {
                return ResourceManager.GetString("SD_Valve04", resourceCulture);
            }
        }

        public static string SD_Valve05 {
            get {
                return ResourceManager.GetString("SD_Valve05", resourceCulture);
            }
        }

        public static string SD_Valve06 {
            get {
                return ResourceManager.GetString("SD_Valve06", resourceCulture);
            }
        }

        public static string SD_Valve07 {
            get {
                return ResourceManager.GetString("SD_Valve07", resourceCulture);
            }
        }

        public static string SD_Valve08 {
            get {
                return ResourceManager.GetString("SD_Valve08", resourceCulture);
            }
        }

        public static string SD_Valve09 {
            get {
                return ResourceManager.GetString("SD_Valve09", resourceCulture);
            }
        }

        public static string SD_Valve10 {
            get {
                return ResourceManager.GetString("SD_Valve10", resourceCulture);
            }
        }

        public static string SD_Valve11 {
            get {
                return ResourceManager.GetString("SD_Valve11", resourceCulture);
            }
        }
        
        public static string SDC_Accuracy {
            get {
                return ResourceManager.GetString("SDC_Accuracy", resourceCulture);
            }
        }
        
        public static string SDC_AccuracyTooltip {
            get {
                return ResourceManager.GetString("SDC_AccuracyTooltip", resourceCulture);
            }
        }
        
        public static string SDC_AllNetworks {
            get {
                return ResourceManager.GetString("SDC_AllNetworks", resourceCulture);
            }
        }
        
        public static string SDC_AllNetworksTooltip {
            get {
                return ResourceManager.GetString("SDC_AllNetworksTooltip", resourceCulture);
            }
        }
        
        public static string SDC_AltitudeCorrection {
            get {
                return ResourceManager.GetString("SDC_AltitudeCorrection", resourceCulture);
            }
        }
        
        public static string SDC_AltitudeCorrectionTooltip {
            get {
                return ResourceManager.GetString("SDC_AltitudeCorrectionTooltip", resourceCulture);
            }
        }
        
        public static string SDC_AltitudeReference {
            get {
                return ResourceManager.GetString("SDC_AltitudeReference", resourceCulture);
            }
        }
        
        public static string SDC_AltitudeReferenceTooltip {
            get {
                return ResourceManager.GetString("SDC_AltitudeReferenceTooltip", resourceCulture);
            }
        }
        
        public static string SDC_BasicCalculation {
            get {
                return ResourceManager.GetString("SDC_BasicCalculation", resourceCulture);
            }
        }
        
        public static string SDC_CapacityUserControl_01 {
            get {
                return ResourceManager.GetString("SDC_CapacityUserControl_01", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_01 {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_01", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_02 {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_02", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_03 {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_03", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_04 {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_04", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_05 {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_05", resourceCulture);
            }
        }
        
        public static string SDC_CapacityViewModel_TooManyIterations {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_TooManyIterations", resourceCulture);
            }
        }

        public static string SDC_CapacityViewModel_TooManyIterationsPressureloop {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_TooManyIterationsPressureloop", resourceCulture);
            }
        }

        public static string SDC_CapacityViewModel_TooManyIterationsStations {
            get {
                return ResourceManager.GetString("SDC_CapacityViewModel_TooManyIterationsStations", resourceCulture);
            }
        }
        
        public static string SDC_ConnectionTolerance {
            get {
                return ResourceManager.GetString("SDC_ConnectionTolerance", resourceCulture);
            }
        }
        
        public static string SDC_ConnectionToleranceTooltip {
            get {
                return ResourceManager.GetString("SDC_ConnectionToleranceTooltip", resourceCulture);
            }
        }
        
        public static string SDC_DayTemperature {
            get {
                return ResourceManager.GetString("SDC_DayTemperature", resourceCulture);
            }
        }
        
        public static string SDC_DayTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDC_DayTemperatureTooltip", resourceCulture);
            }
        }
        
        public static string SDC_GasTemperature {
            get {
                return ResourceManager.GetString("SDC_GasTemperature", resourceCulture);
            }
        }
        
        public static string SDC_GasTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDC_GasTemperatureTooltip", resourceCulture);
            }
        }
        
        public static string SDC_LogCalculationStarted {
            get {
                return ResourceManager.GetString("SDC_LogCalculationStarted", resourceCulture);
            }
        }
        
        public static string SDC_MaxPConsumerDistance {
            get {
                return ResourceManager.GetString("SDC_MaxPConsumerDistance", resourceCulture);
            }
        }
        
        public static string SDC_MaxPConsumerDistanceTooltip {
            get {
                return ResourceManager.GetString("SDC_MaxPConsumerDistanceTooltip", resourceCulture);
            }
        }
        
        public static string SDC_N_1Results {
            get {
                return ResourceManager.GetString("SDC_N-1Results", resourceCulture);
            }
        }
        
        public static string SDC_N_1ResultsTooltip {
            get {
                return ResourceManager.GetString("SDC_N_1ResultsTooltip", resourceCulture);
            }
        }
        
        public static string SDC_N_1StationCapacity {
            get {
                return ResourceManager.GetString("SDC_N-1StationCapacity", resourceCulture);
            }
        }
        
        public static string SDC_N_1StationCapacityTooltip {
            get {
                return ResourceManager.GetString("SDC_N_1StationCapacityTooltip", resourceCulture);
            }
        }
        
        public static string SDC_N_1StationDistance {
            get {
                return ResourceManager.GetString("SDC_N-1StationDistance", resourceCulture);
            }
        }
        
        public static string SDC_N_1StationDistanceTooltip {
            get {
                return ResourceManager.GetString("SDC_N_1StationDistanceTooltip", resourceCulture);
            }
        }
        
        public static string SDC_N1StationOptions {
            get {
                return ResourceManager.GetString("SDC_N1StationOptions", resourceCulture);
            }
        }

        public static string SDC_Network {
            get {
                return ResourceManager.GetString("SDC_Network", resourceCulture);
            }
        }
        
        public static string SDC_Parameters {
            get {
                return ResourceManager.GetString("SDC_Parameters", resourceCulture);
            }
        }
        
        public static string SDC_PassOnConsumption {
            get {
                return ResourceManager.GetString("SDC_PassOnConsumption", resourceCulture);
            }
        }
        
        public static string SDC_PassOnConsumptionTooltip {
            get {
                return ResourceManager.GetString("SDC_PassOnConsumptionTooltip", resourceCulture);
            }
        }
        
        public static string SDC_ProjectedPipelines {
            get {
                return ResourceManager.GetString("SDC_ProjectedPipelines", resourceCulture);
            }
        }
        
        public static string SDC_ProjectedPipelinesTooltip {
            get {
                return ResourceManager.GetString("SDC_ProjectedPipelinesTooltip", resourceCulture);
            }
        }
        
        public static string SDC_ShowLog {
            get {
                return ResourceManager.GetString("SDC_ShowLog", resourceCulture);
            }
        }
        
        public static string SDC_ShowLogTooltip {
            get {
                return ResourceManager.GetString("SDC_ShowLogTooltip", resourceCulture);
            }
        }
        
        public static string SDC_Start {
            get {
                return ResourceManager.GetString("SDC_Start", resourceCulture);
            }
        }
        
        public static string SDC_StationExternalPressure {
            get {
                return ResourceManager.GetString("SDC_StationExternalPressure", resourceCulture);
            }
        }
        
        public static string SDC_StationExternalPressureTooltip {
            get {
                return ResourceManager.GetString("SDC_StationExternalPressureTooltip", resourceCulture);
            }
        }
        
        public static string SDC_StationLimiting {
            get {
                return ResourceManager.GetString("SDC_StationLimiting", resourceCulture);
            }
        }
        
        public static string SDC_StationLimitingTooltip {
            get {
                return ResourceManager.GetString("SDC_StationLimitingTooltip", resourceCulture);
            }
        }

        public static string SDC_StationOptions {
            get {
                return ResourceManager.GetString("SDC_StationOptions", resourceCulture);
            }
        }
        
        public static string SDC_StationRegulators {
            get {
                return ResourceManager.GetString("SDC_StationRegulators", resourceCulture);
            }
        }
        
        public static string SDC_StationRegulatorsTooltip {
            get {
                return ResourceManager.GetString("SDC_StationRegulatorsTooltip", resourceCulture);
            }
        }
        
        public static string SDC_Stop {
            get {
                return ResourceManager.GetString("SDC_Stop", resourceCulture);
            }
        }
        
        public static string SDC_UseN_1 {
            get {
                return ResourceManager.GetString("SDC_UseN-1", resourceCulture);
            }
        }
        
        public static string SDC_UseN_1Fence {
            get {
                return ResourceManager.GetString("SDC_UseN_1Fence", resourceCulture);
            }
        }
        
        public static string SDC_UseN_1FenceTooltip {
            get {
                return ResourceManager.GetString("SDC_UseN_1FenceTooltip", resourceCulture);
            }
        }
        
        public static string SDC_UseN_1Tooltip {
            get {
                return ResourceManager.GetString("SDC_UseN_1Tooltip", resourceCulture);
            }
        }
        
        public static string SDCD_Accept {
            get {
                return ResourceManager.GetString("SDCD_Accept", resourceCulture);
            }
        }
        
        public static string SDCD_AcceptTooltip {
            get {
                return ResourceManager.GetString("SDCD_AcceptTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_BasicParameters {
            get {
                return ResourceManager.GetString("SDCD_BasicParameters", resourceCulture);
            }
        }
        
        public static string SDCD_DesignAll {
            get {
                return ResourceManager.GetString("SDCD_DesignAll", resourceCulture);
            }
        }
        
        public static string SDCD_DesignDiameter {
            get {
                return ResourceManager.GetString("SDCD_DesignDiameter", resourceCulture);
            }
        }
        
        public static string SDCD_DesignInDesign {
            get {
                return ResourceManager.GetString("SDCD_DesignInDesign", resourceCulture);
            }
        }
        
        public static string SDCD_DesignMarked {
            get {
                return ResourceManager.GetString("SDCD_DesignMarked", resourceCulture);
            }
        }
        
        public static string SDCD_DesignParameters {
            get {
                return ResourceManager.GetString("SDCD_DesignParameters", resourceCulture);
            }
        }
        
        public static string SDCD_DesignPressure {
            get {
                return ResourceManager.GetString("SDCD_DesignPressure", resourceCulture);
            }
        }
        
        public static string SDCD_DesignPressureTooltip {
            get {
                return ResourceManager.GetString("SDCD_DesignPressureTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_DesignTemperature {
            get {
                return ResourceManager.GetString("SDCD_DesignTemperature", resourceCulture);
            }
        }
        
        public static string SDCD_DesignTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDCD_DesignTemperatureTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_DiameterSelection {
            get {
                return ResourceManager.GetString("SDCD_DiameterSelection", resourceCulture);
            }
        }
        
        public static string SDCD_DiameterSelectionTooltip {
            get {
                return ResourceManager.GetString("SDCD_DiameterSelectionTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_InitMinDiameter {
            get {
                return ResourceManager.GetString("SDCD_InitMinDiameter", resourceCulture);
            }
        }
        
        public static string SDCD_InitMinDiameterTooltip {
            get {
                return ResourceManager.GetString("SDCD_InitMinDiameterTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_MaterialType {
            get {
                return ResourceManager.GetString("SDCD_MaterialType", resourceCulture);
            }
        }
        
        public static string SDCD_MaterialTypeTooltip {
            get {
                return ResourceManager.GetString("SDCD_MaterialTypeTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_MaxDiameterIncreaseFistStep {
            get {
                return ResourceManager.GetString("SDCD_MaxDiameterIncreaseFistStep", resourceCulture);
            }
        }
        
        public static string SDCD_MaxDiameterIncreaseFistStepTooltip {
            get {
                return ResourceManager.GetString("SDCD_MaxDiameterIncreaseFistStepTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1DesignTemperature {
            get {
                return ResourceManager.GetString("SDCD_Nmin1DesignTemperature", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1DesignTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDCD_Nmin1DesignTemperatureTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1Option {
            get {
                return ResourceManager.GetString("SDCD_Nmin1Option", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1OptionTooltip {
            get {
                return ResourceManager.GetString("SDCD_Nmin1OptionTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1Parameters {
            get {
                return ResourceManager.GetString("SDCD_Nmin1Parameters", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1StationsCapLimit {
            get {
                return ResourceManager.GetString("SDCD_Nmin1StationsCapLimit", resourceCulture);
            }
        }
        
        public static string SDCD_Nmin1StationsCapLimitTooltip {
            get {
                return ResourceManager.GetString("SDCD_Nmin1StationsCapLimitTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_Reject {
            get {
                return ResourceManager.GetString("SDCD_Reject", resourceCulture);
            }
        }
        
        public static string SDCD_RejectTooltip {
            get {
                return ResourceManager.GetString("SDCD_RejectTooltip", resourceCulture);
            }
        }
        
        public static string SDCD_ResetDesignQuestion {
            get {
                return ResourceManager.GetString("SDCD_ResetDesignQuestion", resourceCulture);
            }
        }
    }
}
