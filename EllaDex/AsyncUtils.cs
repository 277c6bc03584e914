#define VERBOSE

using Serilog;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EllaDex
{
    public static class AsyncUtils
    {
        /// <summary>
        /// Run the func on the Dispatcher.
        /// WARNING - must not deploy message boxes from inside this, async or not
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public static async Task DispatcherIfNecessaryAsync(Func<Task> func)
        {
            // With no running Application (shutdown, unit tests) the func is silently skipped and
            // the returned task completes without running it.
            if (Application.Current is null)
                return;

            if (Application.Current.Dispatcher.CheckAccess())
            {
                await func();
            }
            else
            {
                // InvokeAsync(func) yields a DispatcherOperation<Task>: the outer await waits until
                // func returns its task, the inner one until that task has finished.
                await await Application.Current.Dispatcher.InvokeAsync(func);
            }
        }

        //MessageBox not allowed
        public static void DispatcherIfNecessary(Action action,
            [CallerMemberName] string callingMember = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (Application.Current is null)
                return;

            if (Application.Current.Dispatcher.CheckAccess())
            {
                action.Invoke();
                return;
            }
            // Dispatcher.Invoke blocks this thread until the action finishes on the UI thread, so
            // calling it while the UI thread waits on this one deadlocks.
            Application.Current.Dispatcher.Invoke(action);
        }
        /// <summary>
        /// Asymetric dispatch, wont wait for result, dont use this to indicate any form of transaction is happening
        /// Can also hide errors, since the exceptions only manifest on the UI dispatcher
        /// </summary>
        public static void DispatcherIfNecessaryFast(Action action)
        {
            if (Application.Current is null)
                return;

            if (Application.Current.Dispatcher.CheckAccess())
            {
                action.Invoke();
                return;
            }
            // BeginInvoke queues the action and returns at once; exceptions it throws surface on
            // the UI dispatcher, not to the caller.
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Conditional("DEBUG") removes both the call sites and their argument evaluation from
        /// non-DEBUG builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReportThread([CallerMemberName] string callingMember = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            Serilog.Log.Verbose("We are on Thread Id: {CurrentManagedThreadId}, called from {callingMember} in {sourceFilePath} on line {sourceLineNumber} ",
                Environment.CurrentManagedThreadId,
                callingMember,
                sourceFilePath,
                sourceLineNumber);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReportThreadWhenNotOnUI(
            [CallerMemberName] string callingMember = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Managed thread id 1 is taken to be the UI thread; that only holds when the UI runs
            // on the process's first thread.
            if (Environment.CurrentManagedThreadId != 1)
            {
                Serilog.Log.Verbose("We are on Thread Id: {CurrentManagedThreadId}, called from {callingMember} in {sourceFilePath} on line {sourceLineNumber} ",
                Environment.CurrentManagedThreadId,
                callingMember,
                sourceFilePath,
                sourceLineNumber);
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void DebugLog(string message)
        {
            Log.Debug("Debug: {message}", message);
        }

        /// <summary>
        /// Remembers every message ever logged so each distinct text is written once; it grows for
        /// the life of the process.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> messageLog = new();

        [System.Diagnostics.Conditional("DEBUG")]
        public static void DebugLogSingle(string message)
        {
            // The set is not thread safe, so callers on different threads serialise here.
            lock (messageLog)
            {
                if (messageLog.Add(message))
                    Log.Verbose("Single: {message}", message);
            }
        }
    }
}
