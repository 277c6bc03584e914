/*
 * Bundles the four themes that SetThemes applies to a sub-grid layer.
 */
using LordeRel.Themes;

namespace LordeRel.Layers
{
    public record ThemesList(Theme pipelineTheme, Theme consumerTheme, Theme stationTheme, Theme endPointTheme) ;
}
