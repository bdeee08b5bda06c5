/*
 * Helpers that let Unity coroutines wait on Tasks, move an async method onto a pool thread, or
 * yield until the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using UnityEngine;

public static class TaskExtensions
{
	/// <summary>
	/// Yields every frame until the task completes. A faulted task's AggregateException is rethrown
	/// with its stack trace kept; a cancelled task ends quietly.
	/// </summary>
	public static IEnumerator AsIEnumerator(this Task task)
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (task.IsFaulted)
        {
            ExceptionDispatchInfo.Capture(task.Exception).Throw();
        }
    }

    public static IEnumerator<T> AsIEnumerator<T>(this Task<T> task) where T:class
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (task.IsFaulted)
        {
            ExceptionDispatchInfo.Capture(task.Exception).Throw();
        }
        // Reading Result on a cancelled task throws here.
        yield return task.Result;
    }
}
public class WaitForBackgroundThread
{
    /// <summary>
    /// Awaiting this resumes on a thread-pool thread because ConfigureAwait(false) drops Unity's
    /// synchronization context.
    /// </summary>
    public System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter GetAwaiter()
    {
        return System.Threading.Tasks.Task.Run(() => { })
            .ConfigureAwait(false)
            .GetAwaiter();
    }
}


public class WaitForUpdate : CustomYieldInstruction
{
    public override bool keepWaiting
    {
        get
        {
            // Returning false means the coroutine resumes on the next frame.
            return false;
        }
    }
}
