/*
 * Swaps the pipeline colouring theme shown on the network drawing, switches its labels and scaling
 * on or off, and opens or closes a pipeline legend window. Each Show method builds a new theme
 * object for ActiveSubGrid and hands it to ActivePTheme. The toggle methods copy a view-model flag
 * onto IreneVisual and then ask it to redraw. The legend window is kept in _pipeLegenda while it
 * is open, and UpdatePipelineLegend rebinds it to the theme that is active at that moment.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using ZaldeRex;

using LordeRel;
using LordeRel.Themes;

using GalroNo.Services;

using IreneMVVMExtensions.Commands;
using IreneServices;

using irenewpf.ViewModel;

namespace GalroNo.ViewModel;
public partial class MainWindowViewModel
{
    private void ShowPipelineEnergyTheme()
    {
        ActivePTheme = new PipelineEnergyTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowPipelineFlowSpeedTheme()
    {
        ActivePTheme = new PipelineFlowSpeedTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowPipelineLooptijdTheme()
    {
        ActivePTheme = new PipelineLooptijdTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private async Task ShowPipelineVoedingTheme()
    {
        var service = new IreneService(Grid, IreneVisual);

        // The theme is assigned before the service call is awaited, so the new colouring is in
        // place before UpdateSupplyTheme works on the selected visual and subgrid.
        ActivePTheme = new PipelineSupplyTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
        await service.UpdateSupplyTheme(SelectedIreneVisual, ActiveSubGrid).ConfigureAwait(false);
    }
    private void ShowPipelineDesignDifferenceTheme()
    {
        ActivePTheme = new PipeLineDesignDifferenceTheme(ActiveSubGrid);
    }
    private void ShowPipelineCMLTheme()
    {
        throw new NotImplementedException(Properties.Resources.ERR_NotImplemented);
    }
    private void ShowPipelineMLTheme()
    {
        throw new NotImplementedException(Properties.Resources.ERR_NotImplemented);
    }
    private void ShowPipelineParticleTrackingTheme()
    {
        throw new NotImplementedException(Properties.Resources.ERR_NotImplemented);
    }
    private void TogglePipelineThemeText()
    {
        // The flag is copied first because RefreshPipelineThemeText reads ShowPipelineThemeText
        // from IreneVisual.
        IreneVisual.ShowPipelineThemeText = IsPipelineTextEnabled;
        IreneVisual.RefreshPipelineThemeText();
    }
    private void TogglePipelineScaling()
    {
        // The comparison skips the redraw when the visual already matches the flag, so a repeated
        // command costs nothing; refreshScale: false is passed on the redraw.
        if (IreneVisual.ShowPipelineScaling != IsPipelineScalingEnabled)
        {
            IreneVisual.ShowPipelineScaling = IsPipelineScalingEnabled;
            IreneVisual.RefreshPipelineTheme(refreshScale: false);
        }
    }
    private void ShowPipelineLegendWindow()
    {
        // The same call both opens and closes the legend: a null field means no window is open.
        if (_pipeLegenda == null)
        {
            _pipelineLegendViewModel = new LegendViewModel(IreneVisual.ActivePipelineTheme, Properties.Resources.L_PipeLine);

            _pipeLegenda = new GalroNo.View.LegendView(_pipelineLegendViewModel)
            {
                Owner = Application.Current.MainWindow
            };
            // Clearing the field when the window closes, by either path, lets the next call open a
            // fresh window.
            _pipeLegenda.Closed += (a, b) => _pipeLegenda = null;
            // Slot 0 is used for the pipeline legend; the station legend uses slot 1.
            SetLegendaLocation(_pipeLegenda, 0);

            _pipeLegenda.Show();
        }
        else
        {
            _pipeLegenda.Close();
        }
    }

    public void UpdatePipelineLegend()
    {
        // Nothing is done when no legend window is open.
        if (_pipeLegenda == null) return;

        // A new LegendViewModel is built from the current ActivePipelineTheme and set as the
        // window's DataContext. The change goes through DispatcherIfNecessaryFast because a WPF
        // window's properties may only be set on its own thread.
        EllaDex.AsyncUtils.DispatcherIfNecessaryFast(() =>
        {
            _pipeLegenda.DataContext = new LegendViewModel(IreneVisual.ActivePipelineTheme, Properties.Resources.L_PipeLine);
        });
    }
}
