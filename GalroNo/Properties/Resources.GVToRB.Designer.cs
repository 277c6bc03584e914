namespace GalroNo.Properties {
    public partial class Resources {
        
        public static string GV_Regulators01 {
            get {
                return ResourceManager.GetString("GV_Regulators01", resourceCulture);
            }
        }
        
        public static string GV_Regulators02 {
            get {
                return ResourceManager.GetString("GV_Regulators02", resourceCulture);
            }
        }
        
        public static string GV_Regulators03 {
            get {
                return ResourceManager.GetString("GV_Regulators03", resourceCulture);
            }
        }
        
        public static string GV_Regulators04 {
            get {
                return ResourceManager.GetString("GV_Regulators04", resourceCulture);
            }
        }
        
        public static string GV_Regulators05 {
            get {
                return ResourceManager.GetString("GV_Regulators05", resourceCulture);
            }
        }
        
        public static string GV_Regulators06 {
            get {
                return ResourceManager.GetString("GV_Regulators06", resourceCulture);
            }
        }
        
        public static string GV_Regulators07 {
            get {
                return ResourceManager.GetString("GV_Regulators07", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions00 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions00", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions01 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions01", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions02 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions02", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions03 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions03", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions04 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions04", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions05 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions05", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions06 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions06", resourceCulture);
            }
        }
        
        public static string GV_SmallCustomerDefinitions07 {
            get {
                return ResourceManager.GetString("GV_SmallCustomerDefinitions07", resourceCulture);
            }
        }
        
        public static string GV_SubGrid00 {
            get {
                return ResourceManager.GetString("GV_SubGrid00", resourceCulture);
            }
        }
        
        public static string GV_SubGrid01 {
            get {
                return ResourceManager.GetString("GV_SubGrid01", resourceCulture);
            }
        }
        
        public static string GV_SubGrid02 {
            get {
                return ResourceManager.GetString("GV_SubGrid02", resourceCulture);
            }
        }
        
        public static string GV_SubGrid03 {
            get {
                return ResourceManager.GetString("GV_SubGrid03", resourceCulture);
            }
        }
        
        public static string GV_SubGrid04 {
            get {
                return ResourceManager.GetString("GV_SubGrid04", resourceCulture);
            }
        }
        
        public static string GV_SubGrid05 {
            get {
                return ResourceManager.GetString("GV_SubGrid05", resourceCulture);
            }
        }
        
        public static string IMPCAD_Layers_LayerName {
            get {
                return ResourceManager.GetString("IMPCAD_Layers_LayerName", resourceCulture);
            }
        }
        
        public static string IMPCAD_Layers_SelectAll {
            get {
                return ResourceManager.GetString("IMPCAD_Layers_SelectAll", resourceCulture);
            }
        }
        
        public static string IMPCAD_Layers_Selected {
            get {
                return ResourceManager.GetString("IMPCAD_Layers_Selected", resourceCulture);
            }
        }
        
        public static string IMPCAD_Layers_Title {
            get {
                return ResourceManager.GetString("IMPCAD_Layers_Title", resourceCulture);
            }
        }
        
        public static string JoinSubGrids_Message {
            get {
                return ResourceManager.GetString("JoinSubGrids_Message", resourceCulture);
            }
        }
        
        public static string JoinSubGrids_Title {
            get {
                return ResourceManager.GetString("JoinSubGrids_Title", resourceCulture);
            }
        }
        
        public static string L_Consumer {
            get {
                return ResourceManager.GetString("L_Consumer", resourceCulture);
            }
        }
        
        public static string L_EndPoint {
            get {
                return ResourceManager.GetString("L_EndPoint", resourceCulture);
            }
        }
        
        public static string L_PipeLine {
            get {
                return ResourceManager.GetString("L_PipeLine", resourceCulture);
            }
        }
        
        public static string L_Station {
            get {
                return ResourceManager.GetString("L_Station", resourceCulture);
            }
        }
        
        public static string LanguageChanged {
            get {
                return ResourceManager.GetString("LanguageChanged", resourceCulture);
            }
        }
        
        public static string LG_ResetLimits {
            get {
                return ResourceManager.GetString("LG_ResetLimits", resourceCulture);
            }
        }
        
        public static string LG_ResetLimitsTooltip {
            get {
                return ResourceManager.GetString("LG_ResetLimitsTooltip", resourceCulture);
            }
        }
        
        public static string LOG_Title {
            get {
                return ResourceManager.GetString("LOG_Title", resourceCulture);
            }
        }
        
        public static string ManualFileName {
            get {
                return ResourceManager.GetString("ManualFileName", resourceCulture);
            }
        }
        
        public static string Markings_Error {
            get {
                return ResourceManager.GetString("Markings_Error", resourceCulture);
            }
        }
        
        public static string MSG_LoadedIntoGrid {
            get {
                return ResourceManager.GetString("MSG_LoadedIntoGrid", resourceCulture);
            }
        }
        
        public static string MV_MapColorScaleBlackWhite {
            get {
                return ResourceManager.GetString("MV_MapColorScaleBlackWhite", resourceCulture);
            }
        }
        
        public static string MV_MapColorScaleColor {
            get {
                return ResourceManager.GetString("MV_MapColorScaleColor", resourceCulture);
            }
        }
        
        public static string MV_MapColorScaleGray {
            get {
                return ResourceManager.GetString("MV_MapColorScaleGray", resourceCulture);
            }
        }
        
        public static string MV_MapColorScaleSoft {
            get {
                return ResourceManager.GetString("MV_MapColorScaleSoft", resourceCulture);
            }
        }
        
        public static string N_1R_ShowLargeConsumers {
            get {
                return ResourceManager.GetString("N_1R_ShowLargeConsumers", resourceCulture);
            }
        }
        
        public static string N_1R_ShowLowPressure {
            get {
                return ResourceManager.GetString("N_1R_ShowLowPressure", resourceCulture);
            }
        }
        
        public static string N_1R_Title {
            get {
                return ResourceManager.GetString("N_1R_Title", resourceCulture);
            }
        }
        
        public static string N_1R_ZoomToLowestPressure {
            get {
                return ResourceManager.GetString("N_1R_ZoomToLowestPressure", resourceCulture);
            }
        }
        
        public static string N_1R_ZoomToStation {
            get {
                return ResourceManager.GetString("N_1R_ZoomToStation", resourceCulture);
            }
        }
        
        public static string N_1Results_CalcCapacity {
            get {
                return ResourceManager.GetString("N_1Results_CalcCapacity", resourceCulture);
            }
        }
        
        public static string N_1Results_Flow {
            get {
                return ResourceManager.GetString("N_1Results_Flow", resourceCulture);
            }
        }
        
        public static string N_1Results_MaxCapacity {
            get {
                return ResourceManager.GetString("N_1Results_MaxCapacity", resourceCulture);
            }
        }
        
        public static string N_1Results_MinPressure {
            get {
                return ResourceManager.GetString("N_1Results_MinPressure", resourceCulture);
            }
        }
        
        public static string N_1Results_Order {
            get {
                return ResourceManager.GetString("N_1Results_Order", resourceCulture);
            }
        }
        
        public static string N_1Results_ReferenceMinPressure {
            get {
                return ResourceManager.GetString("N_1Results_ReferenceMinPressure", resourceCulture);
            }
        }
        
        public static string N_1Results_StationGroup {
            get {
                return ResourceManager.GetString("N_1Results_StationGroup", resourceCulture);
            }
        }
        
        public static string N_1Results_StationIDUnknown {
            get {
                return ResourceManager.GetString("N_1Results_StationIDUnknown", resourceCulture);
            }
        }
        
        public static string N_1Results_SumCalculatedDemand {
            get {
                return ResourceManager.GetString("N_1Results_SumCalculatedDemand", resourceCulture);
            }
        }
        
        public static string N_1Results_SumCalculatedDemandNodeConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumCalculatedDemandNodeConsumers", resourceCulture);
            }
        }
        
        public static string N_1Results_SumCalculatedDemandPipelineConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumCalculatedDemandPipelineConsumers", resourceCulture);
            }
        }
        
        public static string N_1Results_SumCalculatedDemandProfileConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumCalculatedDemandProfileConsumers", resourceCulture);
            }
        }
        
        public static string N_1Results_SumPassedOnConsumption {
            get {
                return ResourceManager.GetString("N_1Results_SumPassedOnConsumption", resourceCulture);
            }
        }
        
        public static string N_1Results_SumPeakDemand {
            get {
                return ResourceManager.GetString("N_1Results_SumPeakDemand", resourceCulture);
            }
        }
        
        public static string N_1Results_SumPeakDemandNodeConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumPeakDemandNodeConsumers", resourceCulture);
            }
        }
        
        public static string N_1Results_SumPeakDemandPipelineConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumPeakDemandPipelineConsumers", resourceCulture);
            }
        }
        
        public static string N_1Results_SumPeakDemandProfileConsumers {
            get {
                return ResourceManager.GetString("N_1Results_SumPeakDemandProfileConsumers", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string OPENFILE_ERR_NoGridCreated {
            get {
                return ResourceManager.GetString("OPENFILE_ERR_NoGridCreated", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterCAD {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterCAD", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterDXF {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterDXF", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterFence {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterFence", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterIrene {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterIrene", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterNotes {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterNotes", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterPDF {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterPDF", resourceCulture);
            }
        }
        
        public static string OPENFILE_FIleFilterTemplate {
            get {
                return ResourceManager.GetString("OPENFILE_FIleFilterTemplate", resourceCulture);
            }
        }
        
        public static string OPENFILE_FileFilterWorkplan {
            get {
                return ResourceManager.GetString("OPENFILE_FileFilterWorkplan", resourceCulture);
            }
        }
        
        public static string PDFDialogTitle {
            get {
                return ResourceManager.GetString("PDFDialogTitle", resourceCulture);
            }
        }
        
        public static string PDFExport01 {
            get {
                return ResourceManager.GetString("PDFExport01", resourceCulture);
            }
        }
        
        public static string PDFExport02 {
            get {
                return ResourceManager.GetString("PDFExport02", resourceCulture);
            }
        }
        
        public static string PDFExport03 {
            get {
                return ResourceManager.GetString("PDFExport03", resourceCulture);
            }
        }
        
        public static string PDFExport04 {
            get {
                return ResourceManager.GetString("PDFExport04", resourceCulture);
            }
        }
        
        public static string PDFExport05 {
            get {
                return ResourceManager.GetString("PDFExport05", resourceCulture);
            }
        }
        
        public static string PDFExport06 {
            get {
                return ResourceManager.GetString("PDFExport06", resourceCulture);
            }
        }
        
        public static string PDFExport07 {
            get {
                return ResourceManager.GetString("PDFExport07", resourceCulture);
            }
        }
        
        public static string PDFExport08 {
            get {
                return ResourceManager.GetString("PDFExport08", resourceCulture);
            }
        }
        
        public static string PDFExport09 {
            get {
                return ResourceManager.GetString("PDFExport09", resourceCulture);
            }
        }
        
        public static string PDFExport10 {
            get {
                return ResourceManager.GetString("PDFExport10", resourceCulture);
            }
        }
        
        public static string PDFExport11 {
            get {
                return ResourceManager.GetString("PDFExport11", resourceCulture);
            }
        }
        
        public static string PDFExport12 {
            get {
                return ResourceManager.GetString("PDFExport12", resourceCulture);
            }
        }
        
        public static string PDFExport13 {
            get {
                return ResourceManager.GetString("PDFExport13", resourceCulture);
            }
        }
        
        public static string PDFExport14 {
            get {
                return ResourceManager.GetString("PDFExport14", resourceCulture);
            }
        }
        
        public static string PDFExport15 {
            get {
                return ResourceManager.GetString("PDFExport15", resourceCulture);
            }
        }
        
        public static string PDFExport16 {
            get {
                return ResourceManager.GetString("PDFExport16", resourceCulture);
            }
        }
        
        public static string PDFExport17 {
            get {
                return ResourceManager.GetString("PDFExport17", resourceCulture);
            }
        }
        
        public static string PDFExport18 {
            get {
                return ResourceManager.GetString("PDFExport18", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateCustomerDef {
            get {
                return ResourceManager.GetString("PROGRESS_CreateCustomerDef", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateGas {
            get {
                return ResourceManager.GetString("PROGRESS_CreateGas", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateGrid {
            get {
                return ResourceManager.GetString("PROGRESS_CreateGrid", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateMaterials {
            get {
                return ResourceManager.GetString("PROGRESS_CreateMaterials", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateSmallCustomerDef {
            get {
                return ResourceManager.GetString("PROGRESS_CreateSmallCustomerDef", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateSubGrid {
            get {
                return ResourceManager.GetString("PROGRESS_CreateSubGrid", resourceCulture);
            }
        }
        
        public static string PROGRESS_CreateYearTemperatures {
            get {
                return ResourceManager.GetString("PROGRESS_CreateYearTemperatures", resourceCulture);
            }
        }
        
        public static string PROGRESS_UpdateEnergyValues {
            get {
                return ResourceManager.GetString("PROGRESS_UpdateEnergyValues", resourceCulture);
            }
        }
        
        public static string RB_Definitions_Header {
            get {
                return ResourceManager.GetString("RB_Definitions_Header", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenClimateDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenClimateDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenClimateDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenClimateDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenErrorConditionsDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenErrorConditionsDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenErrorConditionsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenErrorConditionsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenFlowProfilesDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenFlowProfilesDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenFlowProfilesDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenFlowProfilesDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenGassesDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenGassesDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenGassesDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenGassesDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenLargeConsumersDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenLargeConsumersDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenLargeConsumersDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenLargeConsumersDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenMarkingQueriesDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenMarkingQueriesDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenMarkingQueriesDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenMarkingQueriesDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenMaterialsDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenMaterialsDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenMaterialsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenMaterialsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenPressureProfilesDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenPressureProfilesDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenPressureProfilesDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenPressureProfilesDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenRegulatorsDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenRegulatorsDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenRegulatorsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenRegulatorsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenSmallConsumersDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenSmallConsumersDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenSmallConsumersDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenSmallConsumersDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenSubgridsDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenSubgridsDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenSubgridsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenSubgridsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenWorkplansDialog {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenWorkplansDialog", resourceCulture);
            }
        }
        
        public static string RB_Definitions_OpenWorkplansDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Definitions_OpenWorkplansDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Altitude {
            get {
                return ResourceManager.GetString("RB_Draw_Altitude", resourceCulture);
            }
        }
        
        public static string RB_Draw_AltitudeTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_AltitudeTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Compressor {
            get {
                return ResourceManager.GetString("RB_Draw_Compressor", resourceCulture);
            }
        }
        
        public static string RB_Draw_CompressorTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_CompressorTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Consumer {
            get {
                return ResourceManager.GetString("RB_Draw_Consumer", resourceCulture);
            }
        }
        
        public static string RB_Draw_ConsumerTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_ConsumerTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Edit {
            get {
                return ResourceManager.GetString("RB_Draw_Edit", resourceCulture);
            }
        }
        
        public static string RB_Draw_GridVerify {
            get {
                return ResourceManager.GetString("RB_Draw_GridVerify", resourceCulture);
            }
        }
        
        public static string RB_Draw_GridVerifyTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_GridVerifyTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Header {
            get {
                return ResourceManager.GetString("RB_Draw_Header", resourceCulture);
            }
        }
        
        public static string RB_Draw_JoinNetworks {
            get {
                return ResourceManager.GetString("RB_Draw_JoinNetworks", resourceCulture);
            }
        }
        
        public static string RB_Draw_JoinNetworksTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_JoinNetworksTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Note {
            get {
                return ResourceManager.GetString("RB_Draw_Note", resourceCulture);
            }
        }
        
        public static string RB_Draw_NoteTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_NoteTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Pipe {
            get {
                return ResourceManager.GetString("RB_Draw_Pipe", resourceCulture);
            }
        }
        
        public static string RB_Draw_PipeTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_PipeTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_ProfileConsumer {
            get {
                return ResourceManager.GetString("RB_Draw_ProfileConsumer", resourceCulture);
            }
        }
        
        public static string RB_Draw_ProfileConsumerTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_ProfileConsumerTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Station {
            get {
                return ResourceManager.GetString("RB_Draw_Station", resourceCulture);
            }
        }
        
        public static string RB_Draw_StationTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_StationTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Supplier {
            get {
                return ResourceManager.GetString("RB_Draw_Supplier", resourceCulture);
            }
        }
        
        public static string RB_Draw_SupplierTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_SupplierTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_ToggleSnapMode {
            get {
                return ResourceManager.GetString("RB_Draw_ToggleSnapMode", resourceCulture);
            }
        }
        
        public static string RB_Draw_ToggleSnapModeTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_ToggleSnapModeTooltip", resourceCulture);
            }
        }
        
        public static string RB_Draw_Valve {
            get {
                return ResourceManager.GetString("RB_Draw_Valve", resourceCulture);
            }
        }
        
        public static string RB_Draw_ValveTooltip {
            get {
                return ResourceManager.GetString("RB_Draw_ValveTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Consumer {
            get {
                return ResourceManager.GetString("RB_Results_Consumer", resourceCulture);
            }
        }
        
        public static string RB_Results_Consumer_ConsumerLegendTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Consumer_ConsumerLegendTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Consumer_ConsumerScalingTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Consumer_ConsumerScalingTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Consumer_ConsumerTextTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Consumer_ConsumerTextTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_ConsumerTooltip {
            get {
                return ResourceManager.GetString("RB_Results_ConsumerTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_EndPoint {
            get {
                return ResourceManager.GetString("RB_Results_EndPoint", resourceCulture);
            }
        }
        
        public static string RB_Results_EndPoint_EndPointLegendTooltip {
            get {
                return ResourceManager.GetString("RB_Results_EndPoint_EndPointLegendTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_EndPoint_EndPointScalingTooltip {
            get {
                return ResourceManager.GetString("RB_Results_EndPoint_EndPointScalingTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_EndPoint_EndPointTextTooltip {
            get {
                return ResourceManager.GetString("RB_Results_EndPoint_EndPointTextTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_EndPointTooltip {
            get {
                return ResourceManager.GetString("RB_Results_EndPointTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Header {
            get {
                return ResourceManager.GetString("RB_Results_Header", resourceCulture);
            }
        }
        
        public static string RB_Results_Identification {
            get {
                return ResourceManager.GetString("RB_Results_Identification", resourceCulture);
            }
        }
        
        public static string RB_Results_IdentificationTooltip {
            get {
                return ResourceManager.GetString("RB_Results_IdentificationTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe {
            get {
                return ResourceManager.GetString("RB_Results_Pipe", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe_PipelineLegendTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Pipe_PipelineLegendTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe_PipelineScalingTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Pipe_PipelineScalingTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe_PipelineTextTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Pipe_PipelineTextTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe_ToggleFlowDirection {
            get {
                return ResourceManager.GetString("RB_Results_Pipe_ToggleFlowDirection", resourceCulture);
            }
        }
        
        public static string RB_Results_Pipe_ToggleFlowDirectionTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Pipe_ToggleFlowDirectionTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_PipeTooltip {
            get {
                return ResourceManager.GetString("RB_Results_PipeTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Station {
            get {
                return ResourceManager.GetString("RB_Results_Station", resourceCulture);
            }
        }
        
        public static string RB_Results_Station_StationLegendTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Station_StationLegendTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Station_StationScalingTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Station_StationScalingTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_Station_StationTextTooltip {
            get {
                return ResourceManager.GetString("RB_Results_Station_StationTextTooltip", resourceCulture);
            }
        }
        
        public static string RB_Results_StationTooltip {
            get {
                return ResourceManager.GetString("RB_Results_StationTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_ApplyFavoriteMarkings {
            get {
                return ResourceManager.GetString("RB_Start_ApplyFavoriteMarkings", resourceCulture);
            }
        }
        
        public static string RB_Start_ApplyFavoriteMarkingsTooltip {
            get {
                return ResourceManager.GetString("RB_Start_ApplyFavoriteMarkingsTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_Grid {
            get {
                return ResourceManager.GetString("RB_Start_Grid", resourceCulture);
            }
        }
        
        public static string RB_Start_Grid_Tooltip {
            get {
                return ResourceManager.GetString("RB_Start_Grid_Tooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_Manual {
            get {
                return ResourceManager.GetString("RB_Start_Manual", resourceCulture);
            }
        }
        
        public static string RB_Start_ManualTooltip {
            get {
                return ResourceManager.GetString("RB_Start_ManualTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_Maps {
            get {
                return ResourceManager.GetString("RB_Start_Maps", resourceCulture);
            }
        }
        
        public static string RB_Start_Maps_Tooltip {
            get {
                return ResourceManager.GetString("RB_Start_Maps_Tooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_ObjectInfo {
            get {
                return ResourceManager.GetString("RB_Start_ObjectInfo", resourceCulture);
            }
        }
        
        public static string RB_Start_ObjectInfoTooltip {
            get {
                return ResourceManager.GetString("RB_Start_ObjectInfoTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_OpenAssetsDialog {
            get {
                return ResourceManager.GetString("RB_Start_OpenAssetsDialog", resourceCulture);
            }
        }
        
        public static string RB_Start_OpenAssetsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Start_OpenAssetsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_OpenSettingsDialog {
            get {
                return ResourceManager.GetString("RB_Start_OpenSettingsDialog", resourceCulture);
            }
        }
        
        public static string RB_Start_OpenSettingsDialogTooltip {
            get {
                return ResourceManager.GetString("RB_Start_OpenSettingsDialogTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_RemoveNotes {
            get {
                return ResourceManager.GetString("RB_Start_RemoveNotes", resourceCulture);
            }
        }
        
        public static string RB_Start_RemoveNotesTooltip {
            get {
                return ResourceManager.GetString("RB_Start_RemoveNotesTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_SelectMarkings {
            get {
                return ResourceManager.GetString("RB_Start_SelectMarkings", resourceCulture);
            }
        }
        
        public static string RB_Start_SelectMarkingsTooltip {
            get {
                return ResourceManager.GetString("RB_Start_SelectMarkingsTooltip", resourceCulture);
            }
        }
        
        public static string RB_Start_ShowFence {
            get {
                return ResourceManager.GetString("RB_Start_ShowFence", resourceCulture);
            }
        }
        
        public static string RB_Start_ShowFenceTooltip {
            get {
                return ResourceManager.GetString("RB_Start_ShowFenceTooltip", resourceCulture);
            }
        }
    }
}
