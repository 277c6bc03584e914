/*
 * Helpers that run work on the WPF application's dispatcher thread, either directly when already
 * on it or by marshalling the call, plus debug-only logging helpers and a wrapper that observes a
 * task's exceptions. Every dispatcher helper does nothing when there is no current Application.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Serilog;

namespace SelneRen;

public static class AsyncUtils
{
    public static async Task DispatcherIfNecessaryAsync(Func<Task> func)
    {
        if (Application.Current is null)
        {
            return;
        }

        if (Application.Current.Dispatcher.CheckAccess())
        {
            await func();
        }
        else
        {
            // The outer await waits for the dispatcher to start func and hand back its Task, and
            // the inner await waits for that Task, so the caller resumes only after the async work
            // finishes.
            await await Application.Current.Dispatcher.InvokeAsync(func);
        }
    }

    public static void DispatcherIfNecessary(Action action, [CallerMemberName] string callingMember = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (Application.Current is null)
        {
            return;
        }

        if (Application.Current.Dispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            // Invoke blocks the calling thread until the action has run on the dispatcher.
            Application.Current.Dispatcher.Invoke(action);
        }
    }

    public static void DispatcherIfNecessaryFast(Action action)
    {
        if (Application.Current is null)
        {
            return;
        }

        if (Application.Current.Dispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            // BeginInvoke only queues the action, so it may still run after this method returns.
            Application.Current.Dispatcher.BeginInvoke(action);
        }
    }

    /// <summary>
    /// Conditional removes calls, including evaluation of their arguments, from builds without
    /// DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    public static void ReportThread([CallerMemberName] string callingMember = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        Log.Verbose("We are on Thread Id: {CurrentManagedThreadId}, called from {callingMember} in {sourceFilePath} on line {sourceLineNumber} ", Environment.CurrentManagedThreadId, callingMember, sourceFilePath, sourceLineNumber);
    }

    [Conditional("DEBUG")]
    public static void ReportThreadWhenNotOnUI([CallerMemberName] string callingMember = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        if (Environment.CurrentManagedThreadId != 1)
        {
            Log.Verbose("We are on Thread Id: {CurrentManagedThreadId}, called from {callingMember} in {sourceFilePath} on line {sourceLineNumber} ", Environment.CurrentManagedThreadId, callingMember, sourceFilePath, sourceLineNumber);
        }
    }

    [Conditional("DEBUG")]
    public static void DebugLog(string message)
    {
        Log.Debug("Debug: {message}", message);
    }

    /// <summary>
    /// Shared by every thread calling DebugLogSingle, hence the lock; entries are never removed.
    /// </summary>
    private static readonly HashSet<string> messageLog = [];

    [Conditional("DEBUG")]
    public static void DebugLogSingle(string message)
    {
        lock (messageLog)
        {
            // Add returns false for a message already seen, so each distinct text is logged once
            // per process.
            if (messageLog.Add(message))
            {
                Log.Verbose("Single: {message}", message);
            }
        }
    }

    public static async Task SafeFireAndForget(Task task)
    {
        try
        {
            // Cancellation is swallowed silently and any other exception is reduced to its message
            // at Debug level, so nothing from the awaited task is rethrown.
            await task.ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // just consume it, this is not a problem in our case
        }
        catch (Exception ex)
        {
            Log.Debug(ex.Message);
        }
    }
}
