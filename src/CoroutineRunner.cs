/*
 * Spawns a named GameObject holding a new CoroutineRunner, optionally kept across scene loads, and
 * returns that component for callers to use.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CoroutineRunner : MonoBehaviour
{
	public static CoroutineRunner GetNewCoroutineRunner(string name, bool dontDestroyOnLoad = false)
	{
		GameObject gameObject = new GameObject("CoroutineRunner::" + name);
		if (dontDestroyOnLoad)
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
		return gameObject.AddComponent<CoroutineRunner>();
	}
}
