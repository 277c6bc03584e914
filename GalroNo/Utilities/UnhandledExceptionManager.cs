/*
 * Routes unhandled exceptions from the AppDomain, unobserved tasks and the WPF dispatcher into
 * Serilog, then into a single error dialog offering to close the application. Register must run
 * after the WPF Application exists, or dispatcher exceptions are not hooked. The shared
 * _isHandling flag means only the first exception reaching HandleException shows a dialog; later
 * ones are only logged.
 */
using Serilog;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace GalroNo.Utilities;

public static class UnhandledExceptionManager
{
    /// <summary>
    /// Stays 0 until the first exception reaches HandleException, then 1 for the rest of the
    /// process; nothing resets it.
    /// </summary>
    private static int _isHandling;

    public static void Register()
    {
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

        if (Application.Current != null)
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
    }

    private static void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        Log.Error(e.Exception, "DispatcherUnhandledException");

        // With a debugger attached the exception is left unhandled and the dialog is skipped, so
        // the debugger can stop on it.
        if (!Debugger.IsAttached)
        {
            // Chặn crash app
            e.Handled = true;
            HandleException(e.Exception, "UI Thread");
        }
    }

    private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
    {
        Log.Fatal(e.Exception, "UnobservedTaskException");

        // Marking the exception observed stops it from escalating further once the task is
        // collected.
        e.SetObserved();

        HandleException(e.Exception, "TaskScheduler");
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        var ex = e.ExceptionObject as Exception;

        Log.Fatal(ex, "AppDomainUnhandledException");

        HandleException(ex, "AppDomain");
    }
    
    private static void HandleException(Exception? ex, string source)
    {
        // Exchange sets the flag and returns the old value in one atomic step, so two threads
        // cannot both show a dialog.
        if (Interlocked.Exchange(ref _isHandling, 1) == 1)
            return;

        try
        {
            ShowExceptionDialog(ex, source);
        }
        catch
        {
            // If the dialog itself throws, a plain message box showing the exception text serves
            // as the fallback.
            try
            {
                MessageBox.Show(
                    ex?.ToString() ?? "Unknown error",
                    "Fatal error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            catch
            {
                // Never crash inside crash handler
            }
        }
    }
    
    private static void ShowExceptionDialog(
    Exception? ex,
    string source)
    {
        var title =
            "Unexpected error (" + source + ")";

        var message =
            "An unexpected error occurred:\n\n"
            + ex +
            "\n\nThe application may be unstable."
            ;

        var owner =
            Application.Current?.MainWindow;

        var result =
            owner != null
            ? MessageBox.Show(
                owner,
                message +
                "\n\nClose the application?",
                title,
                MessageBoxButton.YesNo,
                MessageBoxImage.Error)

            : MessageBox.Show(
                message +
                "\n\nClose the application?",
                title,
                MessageBoxButton.YesNo,
                MessageBoxImage.Error);

        if (result == MessageBoxResult.Yes)
        {
            // Yes shuts the application down; No keeps it running despite the instability warning.
            Application.Current?.Shutdown();
        }
    }
}
