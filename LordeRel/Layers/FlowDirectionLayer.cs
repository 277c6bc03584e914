/*
 * Draws flow-direction marks for pipeline visuals onto a bitmap and thins them out as the map
 * zooms out. A first pass draws each long enough pipe whose flow is not exactly zero and records
 * it by index in hasFlow. A second pass walks short, narrow pipes and draws one only when more
 * than a zoom-dependent number of uncovered pipes have passed since the last one drawn, and when
 * neither end has a drawn or covered neighbour. The hasFlow dictionary is the state shared by both
 * passes.
 */
using System.Windows.Media;
using ZaldeRex;
using IreneTransformations;

namespace LordeRel.Layers;

public class FlowDirectionLayer : AbstractLayer
{
    private bool _showFlowDirection = false;

    public FlowDirectionLayer() : base(null!, true) 
    { 
        _showLayer = true; 
    }

    public bool ShowFlowDirection
    {
        get => _showFlowDirection;
        set
        {
            if (_showFlowDirection != value)
            {
                _showFlowDirection = value;
            }
        }
    }

    /// <summary>
    /// Setting ShowFlowDirection does not redraw, so this call hands the current flag to the base
    /// DrawBitmap overload.
    /// </summary>
    public Task UpdateFlowDirection(IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
    {
        return DrawBitmap(evisuals, _showFlowDirection, token);
    }

    protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
    {
        // Cancellation only stops the drawing while the layer is active.
        if (!ShowFlowDirection || evisuals == null || !evisuals.Any() || (token.IsCancellationRequested && IsActive))
        {
            return;
        }

        var metersPerPixel = Transformations.MetersPerPixel;
        // Example: with SizeFlowDirection 9 and 2 m per pixel, a mark spans 9 × 2 / 0.45 = 40 m.
        var sizeInMeters = PipelineVisual.SizeFlowDirection * metersPerPixel / 0.45;

        const double NoFlow = 0;
        const double MinPipeLengthToAlwaysDraw = 200;
        const double MinPipeDiameterToAlwaysDraw = 0.25;

        var hasFlow = new Dictionary<int, IPipeline>();
        
        foreach (var pvisual in evisuals.OfType<PipelineVisual>()
                                        .Where(p => p.Pipeline.Length_m > sizeInMeters || p.Pipeline.Length_m > MinPipeLengthToAlwaysDraw && p.Pipeline.Material.Diameter_m > MinPipeDiameterToAlwaysDraw))
        {
            if (token.IsCancellationRequested) { return; }
            
            var pipeline = pvisual.Pipeline;
            
            if (pipeline?.Calc?.Q_m3h is double Q_m3h && Q_m3h == NoFlow) { continue; }
            
            // With a 40 m mark, a 60 m pipe is drawn (40 < 48) while a 45 m pipe is not (40 < 36
            // fails).
            if (pipeline!.Length_m > MinPipeLengthToAlwaysDraw && pipeline.Material.Diameter_m > MinPipeDiameterToAlwaysDraw
                || sizeInMeters < pipeline.Length_m * 0.8)
            {
                pvisual.DrawOnBitmapFlowDirection(dc, bottomLeft, pvisual.GetBrush(), 1);
                
                hasFlow[pipeline.Idx] = pipeline;
            }
        }

        int pipesWithNoFlowAround = 0;
        // This grows steeply as the map zooms out: 1 m per pixel or less gives 1, while 4 m per
        // pixel gives 4^2.4 × 1.5 ≈ 41.8, truncated to 41.
        var maxPipes = (int) (Math.Pow(Math.Max(metersPerPixel, 1), 2.4) * 1.5);

        foreach (var pvisual in evisuals.OfType<PipelineVisual>()
                                        .Where(p => p.Pipeline.Length_m < sizeInMeters && p.Pipeline.Length_m < MinPipeLengthToAlwaysDraw && p.Pipeline.Material.Diameter_m < MinPipeDiameterToAlwaysDraw))
        {
            if (token.IsCancellationRequested) { return; }

            var pipeline = pvisual.Pipeline;

            if (pipeline is not null && pipeline?.Calc?.Q_m3h is double Q_m3h && Q_m3h == NoFlow) { continue; }
            
            // Only pipes whose end nodes both have np above 1 are considered.
            if (pipeline!.Calc.Node1?.np > 1
                && pipeline.Calc.Node2?.np > 1)
            {
                if (pipesWithNoFlowAround > maxPipes
                    && pipeline.Calc.Node1?.lp.Where(p => hasFlow.ContainsKey(p.Idx)).Any() == false
                    && pipeline.Calc.Node2?.lp.Where(p => hasFlow.ContainsKey(p.Idx)).Any() == false)
                {
                    pvisual.DrawOnBitmapFlowDirection(dc, bottomLeft, pvisual.GetBrush(), 1);
                
                    hasFlow[pipeline.Idx] = pipeline;

                    pipesWithNoFlowAround = 0;

                    continue;
                }

                // A neighbour already drawn or covered marks this pipe as covered without drawing
                // it, so coverage spreads along connected pipes in iteration order.
                if (pipeline.Calc.Node1?.lp.Where(p => hasFlow.ContainsKey(p.Idx)).Any() == true
                    || pipeline.Calc.Node2?.lp.Where(p => hasFlow.ContainsKey(p.Idx)).Any() == true)
                {
                    hasFlow[pipeline.Idx] = pipeline;
                }
                else
                {
                    pipesWithNoFlowAround++;
                }
            }
        }
    }
}
