/*
 * Lists the kinds of action as integer-backed values. The first twenty-one, None through
 * ConstructPipeline, carry a Display description looked up by key in EnumResources. The next block
 * continues the numbering with no description attached. The last block adds extra names that reuse
 * an existing member's number instead of creating new values.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    /// <summary>
    /// Binds the converter to the type, so TypeDescriptor-based conversion to and from text, as in
    /// property grids and data binding, goes through EnumDescriptionTypeConverter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eActionDescriptor
    {
        /// <summary>
        /// Description is a resource key, not display text: with ResourceType set,
        /// DisplayAttribute.GetDescription reads the EnumResources property of that name, and
        /// nameof turns a missing key into a compile error. None is 0, the default of any unset
        /// field.
        /// </summary>
        [Display(Description = nameof(EnumResources.ActionNone), ResourceType = typeof(EnumResources))]
        None,
        [Display(Description = nameof(EnumResources.ActionStationState), ResourceType = typeof(EnumResources))]
        StationState,
        [Display(Description = nameof(EnumResources.ActionStationPressure), ResourceType = typeof(EnumResources))]
        StationPressure,
        [Display(Description = nameof(EnumResources.ActionStationCapacity), ResourceType = typeof(EnumResources))]
        StationCapacity,
        [Display(Description = nameof(EnumResources.ActionValveState), ResourceType = typeof(EnumResources))]
        ValveState,
        [Display(Description = nameof(EnumResources.ActionMainState), ResourceType = typeof(EnumResources))]
        MainState,
        [Display(Description = nameof(EnumResources.ActionConsumerState), ResourceType = typeof(EnumResources))]
        ConsumerState,
        [Display(Description = nameof(EnumResources.ActionConsumerDemand), ResourceType = typeof(EnumResources))]
        ConsumerDemand,
        [Display(Description = nameof(EnumResources.ActionProfileConsumerState), ResourceType = typeof(EnumResources))]
        ProfileConsumerState,
        [Display(Description = nameof(EnumResources.ActionProfileConsumerDemand), ResourceType = typeof(EnumResources))]
        ProfileConsumerDemand,
        [Display(Description = nameof(EnumResources.ActionGasbagBuild), ResourceType = typeof(EnumResources))]
        GasbagBuild,
        [Display(Description = nameof(EnumResources.ActionBypassState), ResourceType = typeof(EnumResources))]
        BypassState,
        [Display(Description = nameof(EnumResources.ActionBypassBuild), ResourceType = typeof(EnumResources))]
        BypassBuild,
        [Display(Description = nameof(EnumResources.ActionLeakBuild), ResourceType = typeof(EnumResources))]
        LeakBuild,
        [Display(Description = nameof(EnumResources.ActionEndWorkplan), ResourceType = typeof(EnumResources))]
        EndWorkplan,
        [Display(Description = nameof(EnumResources.ActionSplitPipeline), ResourceType = typeof(EnumResources))]
        SplitPipeline,
        [Display(Description = nameof(EnumResources.ActionConstructStation), ResourceType = typeof(EnumResources))]
        ConstructStation,
        [Display(Description = nameof(EnumResources.ActionConstructValve), ResourceType = typeof(EnumResources))]
        ConstructValve,
        [Display(Description = nameof(EnumResources.ActionConstructConsumer), ResourceType = typeof(EnumResources))]
        ConstructConsumer,
        [Display(Description = nameof(EnumResources.ActionConstructProfileConsumer), ResourceType = typeof(EnumResources))]
        ConstructProfileConsumer,
        [Display(Description = nameof(EnumResources.ActionConstructPipeline), ResourceType = typeof(EnumResources))]
        ConstructPipeline,

        // Further values the callers name.
        AbortOperation,
        /// <summary>
        /// The numbering runs on from the first block: AbortOperation is 21, this is 22, up to
        /// WaneNwActionerValveSetAperture at 76. Inserting or reordering any member above shifts
        /// every later number wherever values are stored as integers.
        /// </summary>
        AddLinearProfileFloor,
        AddPipeline,
        ClosePipeline,
        ConsumerConnect,
        ConsumerDisconnect,
        ConsumerOutOfService,
        Cut,
        CutPipeline,
        Depressuriz,
        Dig,
        DistNwActionerControlFlow,
        DistNwActionerControlPressure,
        Drill,
        FlowProfileStation,
        GasBagActionerCalculate,
        GcsProfileConsumer,
        HydModelActionerPipeData,
        HydModelActionerPressureSetDownStream,
        HydModelActionerSetConsumption,
        HydModelActionerSetMinPressure,
        HydModelActionerSetTerminalPressure,
        HydModelActionerStationData,
        HydModelActionerSupplyConsumer,
        HydModuleDistributionActionerValveSetting,
        Inspect,
        JoinPipelines,
        Maintain,
        Operate,
        OperateTap,
        OutOfServiceStation,
        PipeOutOfService,
        PipelineOutOfServiceConverter,
        PressureDecrease,
        PressureIncrease,
        PressureProfileStation,
        ProfileConsumerConnect,
        ProfileConsumerDisconnect,
        ProfileConsumerOutOfService,
        ReInitialize,
        RemovePipeline,
        Repair,
        Replace,
        SetFlow,
        Squeeze,
        TotalLeakageProfileConsumer,
        UndoByPass,
        ValvOutOfService,
        ValveOpen,
        WaneNwActionerByPass,
        WaneNwActionerPipeSplit,
        WaneNwActionerRealTimeDefault,
        WaneNwActionerSetConsumerDelivery,
        WaneNwActionerSetFlowSense,
        WaneNwActionerSetMeasurementReferenceLevel,
        WaneNwActionerValveSetAperture,

        // The callers' names for the same values.
        SetStationState = StationState,
        /// <summary>
        /// An alias is the same integer as its target, so SetStationPressure == StationPressure
        /// holds. A switch cannot list an alias and its target, or two aliases of one target, as
        /// separate cases without a duplicate-label error.
        /// </summary>
        SetStationPressure = StationPressure,
        SetStationCapacity = StationCapacity,
        /// <summary>
        /// SetStationSetPoint is StationPressure (2) and SetStationMaxCapacity is StationCapacity
        /// (3), so once converted these requests cannot be told apart from the plain pressure or
        /// capacity actions.
        /// </summary>
        SetStationSetPoint = StationPressure,
        SetStationMaxCapacity = StationCapacity,
        SetValveState = ValveState,
        SetPipelineMainState = MainState,
        SetConsumerState = ConsumerState,
        SetConsumerDemand = ConsumerDemand,
        SetProfileConsumerState = ProfileConsumerState,
        SetProfileConsumerDemand = ProfileConsumerDemand,
        /// <summary>
        /// Small-customer names map to the consumer actions (6 and 7), large-customer names to the
        /// profile-consumer actions (8 and 9).
        /// </summary>
        SetSmallCustomerState = ConsumerState,
        SetSmallCustomerDemand = ConsumerDemand,
        SetLargeCustomerState = ProfileConsumerState,
        SetLargeCustomerDemand = ProfileConsumerDemand,
        /// <summary>
        /// GasBag and SetGasbagState both equal GasbagBuild (10); ByPass and BuildBypass equal
        /// BypassBuild (12), while SetBypassState stays on BypassState (11).
        /// </summary>
        GasBag = GasbagBuild,
        SetGasbagState = GasbagBuild,
        SetBypassState = BypassState,
        ByPass = BypassBuild,
        BuildBypass = BypassBuild,
        /// <summary>
        /// For a value with several names Enum.ToString may return any of them, so text made from
        /// these values need not show the name the caller used.
        /// </summary>
        Leak = LeakBuild
    }
}
