/*
 * On closing, the window saves the temperature chances of its view model, then disposes the data
 * context if it supports disposal.
 */
using System;
using System.Windows;
using GalroNo.Definitions.IreneGreen.TemperatureChance;
using GalroNo.Utilities;
using GalroNo.ViewModel;

namespace GalroNo.View;

/// <summary>
/// Interaktionslogik für HourTemperatureChancesGridView.xaml
/// </summary>
public partial class HourTemperatureChancesGridView : Window
{
  public HourTemperatureChancesGridView()
  {
    InitializeComponent();

    // close event handling 
    Closed += OnClosed;
  }

  private void OnClosed(object? sender, EventArgs e)
  {
    // Saving comes before disposal so it still reads a live view model; a data context of any
    // other type is not saved.
    if (DataContext is HourTemperatureChancesVM vm)
      TemperatureChancesSettings.Save(vm.TemperatureChances);
      
    if (DataContext is IDisposable disposable) disposable.Dispose();
   }
}
