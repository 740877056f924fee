using System;
using System.Collections;
using UnityEngine;

// Coroutines that return values
public class Coroutine<T>
{
    RunState state = RunState.Running;

    enum RunState
    {
        Running,
        Paused,
        Cancel
    }

    T returnVal;
    Exception e;

    public Coroutine coroutine;

    /// <summary>
    /// Returns default(T) until a T is yielded. It rethrows a cancellation or the routine's
    /// exception.
    /// </summary>
    public T Value
    {
        get
        {
            // May have been cancelled or thrown
            if (e != null) throw e;

            return returnVal;
        }
    }

    public void Cancel()
    {
        state = RunState.Cancel;
    }
    
    /// <summary>
    /// Pause and Resume do nothing once cancelled.
    /// </summary>
    public void Pause()
    {
        if (state == RunState.Cancel || state == RunState.Paused) return;

        state = RunState.Paused;
    }

    public void Resume()
    {
        if (state == RunState.Cancel || state == RunState.Running) return;

        state = RunState.Running;
    }

    public bool Paused
    {
        get { return state == RunState.Paused; }
    }

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
        state = RunState.Running;

        while (true)
        {
            // Check if need to stop
            if (state == RunState.Cancel)
            {
                this.e = new CoroutineCancelledException();
                yield break;
            }

            // Check if we need to Pause
            while (state == RunState.Paused)
            {
                // Allow other coroutines to continue running
                yield return null; 
            }
            if (state == RunState.Cancel) continue;

            // Check if completed/cancelled/error 
            try
            {
                if (!coroutine.MoveNext())
                    yield break;
            }
            catch (Exception e)
            {
                this.e = e;
                yield break;
            }

            // Check if the current result is a value
            object yielded = coroutine.Current;
            // A null never counts as the result, even when T is a reference type. The first T ends
            // the routine.
            if (yielded != null && yielded is T)
            {
                returnVal = (T)yielded;
                yield break; // Finished
            }

            // Yield the value
            yield return coroutine.Current;
        }
    }
}

public class CoroutineCancelledException : Exception
{
    public CoroutineCancelledException()
        : base("Coroutine was cancelled") { }
}
