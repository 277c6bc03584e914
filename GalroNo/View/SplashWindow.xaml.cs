/*
 * Splash window whose status text and progress repaint at once.
 */
using System.Windows;

namespace GalroNo.View;

public partial class SplashWindow
{
  public SplashWindow() { InitializeComponent(); }

  public void UpdateStatus(string text)
  {
    StatusTextBlock.Text = text;
    // Invoking an empty action at Background priority lets queued higher-priority work such as
    // rendering run first, so the change shows even while the UI thread is busy.
    Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Background);
  }

  public void UpdateProgress(double value)
  {
    ProgressBar.Value = value;
    Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Background);
  }
}
