/*
 * Rebuilds a pipeline, station, consumer or end-point theme for a given sub-grid. Each factory
 * tests the runtime type of the existing theme, creates a new theme of that same type bound to the
 * new sub-grid, and copies only Scaling across. Colour-graded themes take the shared static
 * NumberOfThemeColors at the moment they are built, so changing that count affects only themes
 * created afterwards. A type that is not recognised falls back to the matching None theme.
 */
using System;
using ZaldeRex;

namespace LordeRel.Themes
{
    public class ThemeUtilities
    {
        /// <summary>
        /// Allowed range for the colour count, with 17 as the starting value.
        /// </summary>
        private const int minimumNumberOfThemeColors = 6;
        private const int maximumNumberOfThemeColors = 20;
        private const int defaultNumberOfThemeColors = 17;

        /// <summary>
        /// Shared by all callers, because it is static, so one setting affects every theme built
        /// later.
        /// </summary>
        private static int _numberOfThemeColors = defaultNumberOfThemeColors;

        public static int NumberOfThemeColors
        {
            get => _numberOfThemeColors; set
            {
                if (_numberOfThemeColors != value)
                {
                    // Values outside the range are clamped instead of rejected. Setting 25 stores
                    // 20, and setting 3 stores 6.
                    _numberOfThemeColors = Math.Max(Math.Min(value, maximumNumberOfThemeColors), minimumNumberOfThemeColors);
                }
            }
        }
        /// <summary>
        /// The first type check that matches wins. If one of these theme types derives from
        /// another, the order of the checks decides which type gets rebuilt. pipelineTheme must be
        /// non-null, because a null value ends up in the fallback, where reading Scaling throws.
        /// </summary>
        public static Theme NewPipeLineTheme(Theme pipelineTheme, IGrid grid, ISubGrid sg)
        {
            Theme nt;

            if (pipelineTheme is PipelineNoneTheme)
            {
                // The None theme is the only one that also needs the grid's full set of sub-grids,
                // so grid has to be non-null only on this path and on the fallback.
                nt = new PipelineNoneTheme(sg, grid.SubGrids) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipeLineDesignDifferenceTheme)
            {
                nt = new PipeLineDesignDifferenceTheme(sg) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineDiameterTheme)
            {
                nt = new PipelineDiameterTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineEnergyTheme)
            {
                nt = new PipelineEnergyTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineFlowSpeedTheme)
            {
                nt = new PipelineFlowSpeedTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineFlowTheme)
            {
                nt = new PipelineFlowTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineLooptijdTheme)
            {
                nt = new PipelineLooptijdTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineMaterialTheme)
            {
                // Material, State and Year themes take no colour count. Their colours come from
                // inside the theme, not from NumberOfThemeColors.
                nt = new PipelineMaterialTheme(sg) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelinePressureGradientTheme)
            {
                nt = new PipelinePressureGradientTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelinePressureTheme)
            {
                nt = new PipelinePressureTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineSpeedFlowTheme)
            {
                nt = new PipelineSpeedFlowTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineSpeedTheme)
            {
                nt = new PipelineSpeedTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineStateTheme)
            {
                nt = new PipelineStateTheme(sg) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineSupplyTheme)
            {
                nt = new PipelineSupplyTheme(sg, NumberOfThemeColors) { Scaling = pipelineTheme.Scaling };
            }
            else if (pipelineTheme is PipelineYearTheme)
            {
                nt = new PipelineYearTheme(sg) { Scaling = pipelineTheme.Scaling };
            }
            else
            {
                // Any other theme type is replaced by the None theme, so its specific settings are
                // lost and only Scaling is kept.
                nt = new PipelineNoneTheme(sg, grid.SubGrids) { Scaling = pipelineTheme.Scaling };
            }

            return nt;
        }

        /// <summary>
        /// Same pattern as NewPipeLineTheme. Capacity, pressure, energy and flow themes get the
        /// current colour count, while Limited, LowUpstreamPressure, None and State take only the
        /// sub-grid.
        /// </summary>
        public static Theme NewStationTheme(Theme stationTheme, ISubGrid sg)
        {
            Theme nt;
            if (stationTheme is StationCapacityTheme)
            {
                nt = new StationCapacityTheme(sg, NumberOfThemeColors) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationDownStreamPressureTheme)
            {
                nt = new StationDownStreamPressureTheme(sg, NumberOfThemeColors) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationEnergyTheme)
            {
                nt = new StationEnergyTheme(sg, NumberOfThemeColors) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationFlowTheme)
            {
                nt = new StationFlowTheme(sg, NumberOfThemeColors) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationLimitedTheme)
            {
                nt = new StationLimitedTheme(sg) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationLowUpstreamPressureTheme)
            {
                nt = new StationLowUpstreamPressureTheme(sg) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationNoneTheme)
            {
                nt = new StationNoneTheme(sg) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationStateTheme)
            {
                nt = new StationStateTheme(sg) { Scaling = stationTheme.Scaling };
            }
            else if (stationTheme is StationUpstreamPressureTheme)
            {
                nt = new StationUpstreamPressureTheme(sg, NumberOfThemeColors) { Scaling = stationTheme.Scaling };
            }
            else
            {
                // An unrecognised station theme becomes the None theme, keeping its Scaling.
                nt = new StationNoneTheme(sg) { Scaling = stationTheme.Scaling };
            }
            return nt;
        }

        /// <summary>
        /// Same pattern. Demand, peak and ProfileConsumperSYC themes get the current colour count,
        /// while None and ProfileConsumerDefinition take only the sub-grid.
        /// </summary>
        public static Theme NewConsumerTheme(Theme consumerTheme, ISubGrid sg)
        {
            Theme nt;
            if (consumerTheme is ConsumerCalculatedDemandEnergy)
            {
                nt = new ConsumerCalculatedDemandEnergy(sg, NumberOfThemeColors) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ConsumerCalculatedDemandFlow)
            {
                nt = new ConsumerCalculatedDemandFlow(sg, NumberOfThemeColors) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ConsumerNoneTheme)
            {
                nt = new ConsumerNoneTheme(sg) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ConsumerPeakEnergyTheme)
            {
                nt = new ConsumerPeakEnergyTheme(sg, NumberOfThemeColors) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ConsumerPeakFlowTheme)
            {
                nt = new ConsumerPeakFlowTheme(sg, NumberOfThemeColors) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ProfileConsumerDefinitionTheme)
            {
                nt = new ProfileConsumerDefinitionTheme(sg) { Scaling = consumerTheme.Scaling };
            }
            else if (consumerTheme is ProfileConsumperSYCTheme)
            {
                nt = new ProfileConsumperSYCTheme(sg, NumberOfThemeColors) { Scaling = consumerTheme.Scaling };
            }
            else
            {
                // An unrecognised consumer theme becomes the None theme, keeping its Scaling.
                nt = new ConsumerNoneTheme(sg) { Scaling = consumerTheme.Scaling };
            }
            return nt;
        }

        /// <summary>
        /// sgl may be null. The null-conditional accesses then pass null for the sub-grid, the
        /// active pipeline theme and the capacity options, and leave it to each constructor to
        /// handle that.
        /// </summary>
        public static EndPointTheme NewEndPointTheme(EndPointTheme endpointTheme, Layers.SubGridLayer sgl)
        {
            EndPointTheme nt;

            if (endpointTheme is EndPointNodeTheme)
            {
                // Node end points are built against the layer's active pipeline theme, so they
                // follow whichever pipeline theme is current when this is called.
                nt = new EndPointNodeTheme(sgl?.SubGrid, sgl?.ActivePipelineTheme) { Scaling = endpointTheme.Scaling };
            }
            else if (endpointTheme is EndPointNoneTheme)
            {
                nt = new EndPointNoneTheme(sgl?.SubGrid) { Scaling = endpointTheme.Scaling };
            }
            else if (endpointTheme is EndPointNumberOfConsumersTheme)
            {
                // Capacity options come from the sub-grid's parent. Scaling is passed both to the
                // constructor and through the initializer, so the initializer value is the one
                // left in place after construction.
                nt = new EndPointNumberOfConsumersTheme(sgl?.SubGrid,
                    sgl?.ActivePipelineTheme,
                    sgl?.SubGrid?.Parent?.CapacityOptions,
                    endpointTheme.Scaling)
                { Scaling = endpointTheme.Scaling };
            }
            else if (endpointTheme is EndPointToleranceTheme)
            {
                // The cast cannot fail, because the type check just above passed. It carries the
                // old tolerance over to the new theme, so this is the only end-point theme that
                // keeps a setting besides Scaling.
                nt = new EndPointToleranceTheme(sgl?.SubGrid, ((EndPointToleranceTheme)endpointTheme).Tolerance) { Scaling = endpointTheme.Scaling };
            }
            else
            {
                // An unrecognised end-point theme becomes the None theme, keeping its Scaling.
                nt = new EndPointNoneTheme(sgl?.SubGrid) { Scaling = endpointTheme.Scaling };
            }

            return nt;
        }
    }
}
