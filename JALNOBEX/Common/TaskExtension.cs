using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Exceptions;
using JALNOBEX.Log;

namespace JALNOBEX
{
    /// <summary>
    /// Task helpers: log the fault of a task nobody awaits, wait for one synchronously, or hand
    /// out a completed task.
    /// </summary>
    public static class TaskExtension
    {
        private static readonly Task completed = Task.FromResult(true);

        /// <summary>
        /// Writes the task's exception, if it faults, at the given level with the caller's name,
        /// and marks it observed; returns the task itself.
        /// </summary>
        public static Task LogIfFault(this Task task, LogLevel level, string caller)
        {
            task.ContinueWith(t =>
            {
                var ex = t.Exception.Flatten();
                TenantLocator.ResolveLog("Common.Tasks").Write(level, "{0} failed: {1}", caller, ex.InnerExceptions.Count == 1 ? ex.InnerExceptions[0].ToFlatString() : ex.ToFlatString());
            }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }

        /// <summary>
        /// Blocks until the task ends and rethrows its own exception, not an AggregateException.
        /// </summary>
        public static void WaitForFinish(this Task task)
        {
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocks until the task ends and gives its result, or rethrows its own exception, not an
        /// AggregateException.
        /// </summary>
        public static T ResultUnwrapped<T>(this Task<T> task)
        {
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// The task itself, unless it has not ended within the given milliseconds: then a
        /// TimeoutException with the message.
        /// </summary>
        public static async Task TimeoutAfter(this Task task, int millisecondsTimeout, string message)
        {
            if (task != await Task.WhenAny(task, Task.Delay(millisecondsTimeout)).ConfigureAwait(false))
                throw new TimeoutException(message);
            await task.ConfigureAwait(false);
        }

        /// <summary>
        /// The task's result, unless it has not ended within the given milliseconds: then a
        /// TimeoutException with the message.
        /// </summary>
        public static async Task<T> TimeoutAfter<T>(this Task<T> task, int millisecondsTimeout, string message)
        {
            if (task != await Task.WhenAny(task, Task.Delay(millisecondsTimeout)).ConfigureAwait(false))
                throw new TimeoutException(message);
            return await task.ConfigureAwait(false);
        }

        public static Task VoidTaskResult()
        {
            return completed;
        }
    }

    /// <summary>
    /// ForEach for any sequence (arrays, dictionaries, collections), not only List.
    /// </summary>
    public static class EnumerableExtension
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
