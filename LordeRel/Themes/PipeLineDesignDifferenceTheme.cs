/*
 * Colors pipelines by whether their current material diameter is smaller than, equal to or larger
 * than a stored original diameter, and labels each pipe with that outcome and the material names.
 * DesignDiameterDifference is the one classifier used by both drawing and labeling. A positive
 * result picks theme color result − 1; any other result uses NonThemeBrush, which is built from
 * the subgrid color. Only pipes in operation get labels.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Extensions;
using LordeRel.Properties;
using IreneTransformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace LordeRel.Themes;
public class PipeLineDesignDifferenceTheme : FixedTheme
{
    /// <summary>
    /// Fallback brush for pipes whose classification is not positive; it is assigned in
    /// ResetColorScaling, so it stays null until that method has run with a SubGrid.
    /// </summary>
    public SolidColorBrush NonThemeBrush;

    public PipeLineDesignDifferenceTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameDesignDifference, true, 17)
    {
        if (SubGrid != null)
        {
            ResetLimits();
            // Sizes the palette to the legend: one color per label, with a minimum of one.
            ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
        }
    }
    
    protected sealed override void ResetColorScaling()
    {
        if (SubGrid == null) { return; }
        // One color fewer than there are enum members, matching the index − 1 offset used when
        // drawing.
        ThemeColors.NumberOfColors = Enum.GetValues(typeof(eDesignDifference)).Length - 1;
        NonThemeBrush = new SolidColorBrush(DrawUtils.IreneColorToMediaColor(SubGrid.Color));
        // Freezing makes the brush immutable, so WPF can share it across threads.
        NonThemeBrush.Freeze();

        // The scale runs from one above the lowest member up to the highest member.
        MinScaleValue = (int)Enum.GetValues(typeof(eDesignDifference)).Cast<eDesignDifference>().Min() + 1;
        MaxScaleValue = (int)Enum.GetValues(typeof(eDesignDifference)).Cast<eDesignDifference>().Max();
    }
    
    protected override void Draw<T>(System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
    {
        if (visual is PipelineVisual pipelineVisual)
        {
            DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
        }
    }

    private void DrawPipeline(System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
    {
        // Classifying here can also store the baseline material (see DesignDiameterDifference).
        int index = (int)DesignDiameterDifference(pipelineVisual.Pipeline);
        if (index > 0)
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrushFromIndex(index - 1), GetScalingGeometry(index, scale));
        else
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, NonThemeBrush, scale);
    }

    public SolidColorBrush GetColorBrush(int value)
    {
        if (value > 0) 
            return GetColorBrushFromIndex(value - 1);
        else
            return NonThemeBrush;
    }

    public override IList<ValueItem> GetValues()
    {
        List<ValueItem> result = [];
        if (Items != null)
        {
            // Pipes that are not in operation are skipped, and null items are filtered out.
            result.AddRange(Items.Where(pipe => pipe.State == ePipelineState.InOperation)
                        .Select(pipe => new { pipe, vi = GetValueItem(pipe) })
                        .Where(a => a.vi != null)
                        .Select(a => a.vi));
        }
        return result;
    }

    public override ValueItem GetValueItem<T>(T item)
    {
        if (item is IPipeline pipe && pipe.State == ePipelineState.InOperation)
        {
            return GetValueItem(pipe);
        }
        return null;
    }

    /// <summary>
    /// The label sits above the pipe, centered, no wider than the pipe's Conversion.Distance_mm
    /// length divided by 1000; null text becomes empty.
    /// </summary>
    private static ValueItem GetValueItem(IPipeline pipe)
    {
        var (angle, centerpoint, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
        return new ValueItem(pipe)
        {
            Text = StrDesignDifference(pipe) ?? "",
            Angle = angle,
            Location = centerpoint.ToCS(Transformations.CSdisplay),
            Direction = direction,
            Above = true,
            MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
            Centered = true
        }; ;
    }
    
    protected override void FillLabelsForLegenda()
    {
        var legenda = Enum.GetValues(typeof(eDesignDifference)).Cast<eDesignDifference>();
        LegendaLabels.Clear();
        if (legenda != null)
        {
            foreach (var value in legenda)
            {
                // Only members with a positive value get a legend label, matching the values drawn
                // with theme colors.
                if ((int)value > 0)
                    LegendaLabels.Add(value.GetDisplayDescription());
            }
        }
    }

    /// <summary>
    /// Null when there is no SubGrid; callers check for this.
    /// </summary>
    private IList<IPipeline> Items { get => SubGrid?.Pipelines; }
    
    /// <summary>
    /// Smaller and Larger show "original &gt; current" material names, Same shows only the current
    /// name, and any other outcome gives an empty string.
    /// </summary>
    private static string StrDesignDifference(IPipeline pipeline)
    {
        eDesignDifference designDifference = DesignDiameterDifference(pipeline);
        return designDifference switch
        {
            eDesignDifference.Smaller => designDifference.GetDisplayDescription() + ": " +
                pipeline.Calc.OrigionalMaterialDiameter.Name + " > " + pipeline.Material.Name,
            eDesignDifference.Same => designDifference.GetDisplayDescription() + ": " + pipeline.Material.Name,
            eDesignDifference.Larger => designDifference.GetDisplayDescription() + ": " +
                pipeline.Calc.OrigionalMaterialDiameter.Name + " > " + pipeline.Material.Name,
            _ => "",
        };
    }

    public static eDesignDifference DesignDiameterDifference(IPipeline pipeline)
    {
        // Side effect: when there is no design diameter, the current material is stored as the
        // original. Later comparisons of that pipe then use this value as the baseline.
        if (pipeline.Calc.OrigionalMaterialDiameter == null || pipeline.State != ePipelineState.InOperation)
        {
            if (pipeline.Calc.OrigionalMaterialDiameter == null)
                pipeline.Calc.OrigionalMaterialDiameter = pipeline.Material;
            // Pipes that are not in operation stay Undetermined even when a baseline already
            // exists.
            return eDesignDifference.Undetermined;
        }
        // Rounding to three decimals treats tiny differences as equal: 0.1104 − 0.110 = 0.0004
        // rounds to 0, which gives Same.
        double diffDiameter = Math.Round(pipeline.Material.Diameter_m - pipeline.Calc.OrigionalMaterialDiameter.Diameter_m, 3);
        if (diffDiameter < 0) { return eDesignDifference.Smaller; }
        else if (diffDiameter > 0) { return eDesignDifference.Larger; }
        else { return eDesignDifference.Same; }
    }
}
