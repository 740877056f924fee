/*
 * Runs an enumerator through Coroutine<T>'s wrapper on a MonoBehaviour and returns that wrapper
 * for its value, pause and cancel.
 */
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExt
{
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
    {
        var wrapper = new Coroutine<T>();

        wrapper.coroutine = obj.StartCoroutine(wrapper.InternalRoutine(coroutine));
        
        return wrapper;
    }
}
